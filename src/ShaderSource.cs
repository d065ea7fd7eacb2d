/*
 * Holds GLSL source text for vertex, geometry and fragment stages as static strings. Some use
 * legacy built-ins and have no #version line; others declare #version 110, 330 or 410. Stages only
 * work together when one stage's outputs match the next stage's inputs by name and type. For
 * example, vertexshaderA feeds world-space normals, tangents and bitangents to geometryShaderA,
 * which turns them into coloured lines that fragmentShaderA paints. Likewise fragmentShaderSource4
 * feeds fragmentShaderSource3, and defaultShaderVertex hands a selection value to
 * defaultShaderFragment. Nothing here compiles or links the text.
 */
using OpenTK.Graphics.OpenGL4;

namespace VertexShow
{
    /// <summary>
    /// Each field is plain source text, so an edit only shows up as a compile or link error once
    /// the string reaches OpenGL.
    /// </summary>
    public static class ShaderSource
    {
        /// <summary>
        /// Uses the fixed-function built-ins gl_MultiTexCoord0 and gl_ModelViewProjectionMatrix, so
        /// it needs a compatibility context. It copies selected.x into the varying sel, which
        /// defaultShaderFragment reads under the same name.
        /// </summary>
        public static string defaultShaderVertex = @"
        varying vec2 vTexCoord;
        varying float sel;
        attribute vec2 selected;

        void main(void)
        {	
            vTexCoord = vec2(gl_MultiTexCoord0);
            gl_Position = gl_ModelViewProjectionMatrix * gl_Vertex;
            sel = float(selected.x);	  
        }";

        /// <summary>
        /// Positions go straight to gl_Position with w set to 1 and no matrix, so the incoming data
        /// must already be in clip space. The outputs are grouped in the VertexData block for a
        /// geometry stage, and sel is widened to a vec2.
        /// </summary>
        public static string defaultShaderVertex2 = @"#version 410
            in vec3 position;
            in vec3 normal;
            in vec2 vTexCoord;
            in float sel;           
 
            out VertexData {
                vec2 texCoord;
                vec3 normal;
                vec2 selected;
            } VertexOut;

            void main(void)
            {	
                VertexOut.texCoord = vTexCoord;
                VertexOut.normal = normal;
                gl_Position = vec4(position, 1.0);
                VertexOut.selected = vec2(sel);
            }";

        /// <summary>
        /// Applies only the model matrix, leaving positions in world space; geometryShaderA applies
        /// view and projection afterwards. The bitangent is cross(normal, tangent) scaled by
        /// i_tangent.w, so a w of -1 flips it for mirrored UVs. Attribute locations 0, 1 and 2 must
        /// match the vertex buffer layout.
        /// </summary>
        public static string vertexshaderA = @"#version 330

// attributes
 layout(location = 0) in vec3 i_position; // xyz - position
 layout(location = 1) in vec3 i_normal; // xyz - normal
 layout(location = 2) in vec4 i_tangent; // xyz - tangent, w - handedness

// matrices
 uniform mat4 u_model_mat;
 uniform mat3 u_normal_mat;

// data to geometry shader
 out vec3 o_normal;
 out vec3 o_tangent;
 out vec3 o_bitangent;

///////////////////////////////////////////////////////////////////

 void main(void)
 {
    // position to world coordinates
    gl_Position = u_model_mat * vec4(i_position, 1.0);

    // normal, tangent and bitangent in world coordinates
    o_normal = normalize(u_normal_mat * i_normal);
    o_tangent = normalize(u_normal_mat * i_tangent.xyz);
    o_bitangent = cross(o_normal, o_tangent) * i_tangent.w;
 } ";

        /// <summary>
        /// For each input triangle it emits 24 vertices. Each of the three vertices gets three
        /// 2-vertex lines, one each for normal, tangent and bitangent. The edges form one 4-vertex
        /// strip, and a 2-vertex line shows the face normal. Each line's length in world space is
        /// u_normalScale times the vector's length.
        /// </summary>
        public static string geometryShaderA = @"#version 330

// type of input primitives
 layout(triangles) in;

// type of output primitives and maximum number of new vertices
 // each line requires two vertices
 // vertex normal, tangent and bitangent for each vertex in triangle = 18
 // three lines for edges = 4 (due to usage of line strip output primitive)
 // one line for normal of the triangle = 2
 layout(line_strip, max_vertices = 24) out;

///////////////////////////////////////////////////////////////////

// data from vertex shader for three vertices of the triangle
 in vec3 o_normal[];
 in vec3 o_tangent[];
 in vec3 o_bitangent[];

// matrices
 uniform mat4 u_view_mat;
 uniform mat4 u_proj_mat;

// modifier for size of the normals, tangents and bitangents
 uniform float u_normalScale;

// colors for different type of new lines
 uniform vec4 u_edgeColor;
 uniform vec4 u_faceNormalColor;
 uniform vec4 u_normalColor;
 uniform vec4 u_tangentColor;
 uniform vec4 u_bitangentColor;

// color to fragment shader
 out vec4 o_color;

///////////////////////////////////////////////////////////////////

 void main()
 {
    mat4 viewProjection = u_proj_mat * u_view_mat;

    // normals of each vertex of the triangle
    vec3 nor[3];
    nor[0] = o_normal[0].xyz;
    nor[1] = o_normal[1].xyz;
    nor[2] = o_normal[2].xyz;

    // positions of each vertex of the triangle
    // shifted a bit along normal
    // so there won't be Z fighting when rendered over the mesh
    vec4 pos[3];
    pos[0] = viewProjection * vec4(gl_in[0].gl_Position.xyz + nor[0] * 0.01, 1.0);
    pos[1] = viewProjection * vec4(gl_in[1].gl_Position.xyz + nor[1] * 0.01, 1.0);
    pos[2] = viewProjection * vec4(gl_in[2].gl_Position.xyz + nor[2] * 0.01, 1.0);

    // output normals, tangents and bitangents for each vertex of the triangle
    for(int i=0; i < gl_in.length(); i++)
    {
       // get position of the vertex
       vec3 P = gl_in[i].gl_Position.xyz;

       // create normal for vertex
       o_color = u_normalColor;
       gl_Position = pos[i];
       EmitVertex();
       gl_Position = viewProjection * vec4(P + o_normal[i].xyz * u_normalScale, 1.0);
       EmitVertex();
       EndPrimitive();

       // create tangent for vertex
       o_color = u_tangentColor;
       gl_Position = pos[i];
       EmitVertex();
       gl_Position = viewProjection * vec4(P + o_tangent[i].xyz * u_normalScale, 1.0);
       EmitVertex();
       EndPrimitive();

       // create bitangent for vertex
       o_color = u_bitangentColor;
       gl_Position = pos[i];
       EmitVertex();
       gl_Position = viewProjection * vec4(P + o_bitangent[i].xyz * u_normalScale, 1.0);
       EmitVertex();
       EndPrimitive();
    }

    // create edges for triangle
    o_color = u_edgeColor;
    gl_Position = pos[0];
    EmitVertex();
    gl_Position = pos[1];
    EmitVertex();
    gl_Position = pos[2];
    EmitVertex();
    gl_Position = pos[0];
    EmitVertex();
    // end line strip after four added vertices, so we will get three lines
    EndPrimitive();

    // create normal for triangle
    o_color = u_faceNormalColor;
    // form two vectors from triangle
    vec3 V0 = gl_in[0].gl_Position.xyz - gl_in[1].gl_Position.xyz;
    vec3 V1 = gl_in[2].gl_Position.xyz - gl_in[1].gl_Position.xyz;
    // calculate normal as perpendicular to two vectors of the triangle
    vec3 N = normalize(cross(V1, V0));
    // position as arithmetic average
    vec3 P = (gl_in[0].gl_Position.xyz + gl_in[1].gl_Position.xyz 
                         + gl_in[2].gl_Position.xyz) / 3.0;
    gl_Position = viewProjection * vec4(P, 1.0);
    EmitVertex();
    gl_Position = viewProjection * vec4(P + N * u_normalScale, 1.0);
    EmitVertex();
    EndPrimitive();
 } ";

        /// <summary>
        /// Writes the interpolated o_color from geometryShaderA unchanged. The input name must stay
        /// o_color to link.
        /// </summary>
        public static string fragmentShaderA = @"#version 330

        // color from geometry shader
        in vec4 o_color;

        // color to the framebuffer
        out vec4 resultingColor;

        void main(void)
        {
            // output color to the framebuffer
            resultingColor = o_color;
        } ";

        /// <summary>
        /// When sel is exactly 0 the texel is drawn as is; otherwise myColor is added. For example,
        /// texel (0.5, 0.5, 0.5, 1) plus myColor (0.3, 0, 0, 0) gives (0.8, 0.5, 0.5, 1). Because
        /// sel is interpolated, a triangle whose vertices all carry 0 stays untinted. A triangle
        /// with mixed values is tinted wherever the interpolated sel is not exactly 0.
        /// </summary>
        public static string defaultShaderFragment = @"
        uniform sampler2D myTexture;
        uniform vec4 myColor;
        varying vec2 vTexCoord;
        varying float sel;

        void main(void)
        {
	        if (sel == 0.0)
   		        gl_FragColor = texture2D(myTexture, vTexCoord).rgba;
	        else
		        gl_FragColor = texture2D(myTexture, vTexCoord).rgba + myColor;
        }";

        /// <summary>
        /// The main function has an empty body, so no outputs are written.
        /// </summary>
        public static string vertexshaderempty = @"#version 330 core 
                void main(void)
                {
                }";

        /// <summary>
        /// Same empty body as vertexshaderempty, here labelled as the fragment stage.
        /// </summary>
        public static string fragmentshaderempty = @"#version 330 core 
                void main(void)
                {
                }";

        /// <summary>
        /// Lifts a 2D vertex to (x, y, 0, 1) before the transform matrix. It passes texCoord on as
        /// vertTexCoord, which fragmentShaderSource5 reads.
        /// </summary>
        public static string vertexShaderSource3 = @"
            attribute vec2 vertex;
            attribute vec2 texCoord;
            uniform mat4 transform;
            varying vec2 vertTexCoord;
            void main() {
                //Multiply transform matrix.
                gl_Position = transform * vec4(vertex, 0, 1);
                vertTexCoord = texCoord;
            }";

        /// <summary>
        /// Picks one of four samplers by the horizontal texture coordinate in quarters, then damps
        /// one channel. Below 0.25 green is scaled by 0.15; below 0.5 red by 0.5; below 0.75 blue
        /// by 0.75; the last quarter is unchanged. For example, s = 0.3 samples MyTexture1 and
        /// halves red.
        /// </summary>
        public static string fragmentShaderSource1 = @"
            
            uniform sampler2D MyTexture0;
            uniform sampler2D MyTexture1;
            uniform sampler2D MyTexture2;
            uniform sampler2D MyTexture3;
 
            void main(void)
            {
                if (gl_TexCoord[0].s < 0.25){
                gl_FragColor = texture2D( MyTexture0, gl_TexCoord[0].st );  
                gl_FragColor[1] = gl_FragColor[1] * 0.15;
            }
            else if (gl_TexCoord[0].s < 0.5) {
                gl_FragColor = texture2D( MyTexture1, gl_TexCoord[0].st );  
                gl_FragColor[0] = gl_FragColor[0] * 0.5;
            }
            else if (gl_TexCoord[0].s < 0.75) {
                gl_FragColor = texture2D( MyTexture2, gl_TexCoord[0].st );  
                gl_FragColor[2] = gl_FragColor[2] * 0.75;
            }
            else {
                gl_FragColor = texture2D( MyTexture3, gl_TexCoord[0].st );                
            }}";

        /// <summary>
        /// Stores distance to the light divided by lightRange as the fragment depth. For example, a
        /// point 5 units away with lightRange 20 gets depth 0.25. The colour is always white, and
        /// vertexModel must come from a vertex stage that outputs it.
        /// </summary>
        public static string fragmentShaderSource = @"#version 330
            uniform vec3 lightPosition;
            uniform float lightRange;

            out float fragDepth;
            out vec4 fragColor;

            in vec3 vertexModel;

            void main() 
            {   
                gl_FragDepth = length(lightPosition - vertexModel) / lightRange;  
                fragColor = vec4(1.0);
            }";

        /// <summary>
        /// The fixed light direction has length 1 (0.408² + 0.816² + 0.408² ≈ 1). It is moved into
        /// eye space with w = 0, so mv_matrix's translation does not affect it. Diffuse is
        /// max(-dot(normal, light), 0) times 0.8 plus 0.2 ambient. Specular raises -dot(reflection,
        /// eye) to frag_shininess and clamps at 0, then scales frag_specular.
        /// </summary>
        public static string fragmentShaderSource3 = @"#version 110

            uniform mat4 p_matrix, mv_matrix;
            uniform sampler2D texture;

            varying vec3 frag_position, frag_normal;
            varying vec2 frag_texcoord;
            varying float frag_shininess;
            varying vec4 frag_specular;

            const vec3 light_direction = vec3(0.408248, -0.816497, 0.408248);
            const vec4 light_diffuse = vec4(0.8, 0.8, 0.8, 0.0);
            const vec4 light_ambient = vec4(0.2, 0.2, 0.2, 1.0);
            const vec4 light_specular = vec4(1.0, 1.0, 1.0, 1.0);

            void main()
            {
                vec3 mv_light_direction = (mv_matrix * vec4(light_direction, 0.0)).xyz,
                    normal = normalize(frag_normal),
                    eye = normalize(frag_position),
                    reflection = reflect(mv_light_direction, normal);

                vec4 frag_diffuse = texture2D(texture, frag_texcoord);
                vec4 diffuse_factor = max(-dot(normal, mv_light_direction), 0.0) * light_diffuse;
                vec4 ambient_diffuse_factor = diffuse_factor + light_ambient;
                vec4 specular_factor = max(pow(-dot(reflection, eye), frag_shininess), 0.0) * light_specular;
                gl_FragColor = specular_factor * frag_specular + ambient_diffuse_factor * frag_diffuse;
            }";

        /// <summary>
        /// Although grouped with the fragment strings, it writes gl_Position, so it runs as a
        /// vertex stage. Its varyings match fragmentShaderSource3 by name. The normal is
        /// transformed with w = 0 and is not normalized here; fragmentShaderSource3 normalizes it.
        /// </summary>
        public static string fragmentShaderSource4 = @"
            #version 110

            uniform mat4 p_matrix, mv_matrix;
            uniform sampler2D texture;

            attribute vec3 position, normal;
            attribute vec2 texcoord;
            attribute float shininess;
            attribute vec4 specular;

            varying vec3 frag_position, frag_normal;
            varying vec2 frag_texcoord;
            varying float frag_shininess;
            varying vec4 frag_specular;

            void main()
            {
                vec4 eye_position = mv_matrix * vec4(position, 1.0);
                gl_Position    = p_matrix * eye_position;
                frag_position  = eye_position.xyz;
                frag_normal    = (mv_matrix * vec4(normal, 0.0)).xyz;
                frag_texcoord  = texcoord;
                frag_shininess = shininess;
                frag_specular  = specular;
            }";

        /// <summary>
        /// Rotates window coordinates by 45 degrees and tiles them into 50-pixel cells centred on
        /// (0, 0). Fragments with squared distance below 100 or above 475 are discarded, leaving a
        /// ring from radius 10 to about 21.8. smoothstep blends light to dark between squared
        /// distances 380.25 and 420.25, which is radii 19.5 to 20.5.
        /// </summary>
        public static string fragmentShader_circle_holes = @"
            #version 330 core
            #define M_PI 3.14159265358979323846
 
            const mat2 rotation = mat2( cos(M_PI/4.0), sin(M_PI/4.0),
                            -sin(M_PI/4.0), cos(M_PI/4.0));
            out vec4 fragColor;
            void main(void)
            {
                vec2 pos = mod(rotation * gl_FragCoord.xy, vec2(50.0)) - vec2(25.0);
                float dist_squared = dot(pos, pos);

                if ((dist_squared > 475.0) || (dist_squared < 100.0))
                    discard;
  
                fragColor = mix(vec4(.90, .90, .90, 1.0), vec4(.20, .20, .40, 1.0),
                        smoothstep(380.25, 420.25, dist_squared));
            }";

        /// <summary>
        /// Tiles window coordinates into 50-pixel cells without rotation. For example, pixel (60.5,
        /// 75.5) maps to (-14.5, 0.5); its squared distance is 210.5, below 400, so it is drawn
        /// light. Anything at radius 20 or more is drawn dark.
        /// </summary>
        public static string fragmentShader_holes = @"
            void main(void)
            {
                vec2 pos = mod(gl_FragCoord.xy, vec2(50.0)) - vec2(25.0);
                float dist_squared = dot(pos, pos);

                gl_FragColor = (dist_squared < 400.0) 
                    ? vec4(.90, .90, .90, 1.0)
                    : vec4(.20, .20, .40, 1.0);
            }";

        /// <summary>
        /// The later assignments overwrite green, blue and alpha as fractions of red (0.8). The
        /// result is (0.8, 0.04, 0.056, 0.064), so the fragment is almost transparent unless
        /// blending is off.
        /// </summary>
        public static string fragmentShader_siluett = @"
            void main (void)  
            {     
	            gl_FragColor = vec4(0.8, 0.5, 0.8, 1.0);
                gl_FragColor[1] = gl_FragColor[0] * 0.05;
                gl_FragColor[2] = gl_FragColor[0] * 0.07; 
                gl_FragColor[3] = gl_FragColor[0] * 0.08;
            }";

        /// <summary>
        /// gl_FrontFacing picks the colour: front faces get bluish (0.4, 0.7, 0.8, 0.9), back faces
        /// pale yellow (1.0, 1.0, 0.7, 0.5).
        /// </summary>
        public static string fragmentShaderSource6 = "void main (void) {   if (gl_FrontFacing) {   gl_FragColor = vec4(0.4, 0.7, 0.8, 0.9);    } else gl_FragColor = vec4(1.0, 1.0, 0.7, 0.5);}";

        /// <summary>
        /// Shows the interpolated texture coordinate as red and green, with blue 0 and alpha 0.5.
        /// </summary>
        public static string fragmentShaderSource5 = @"
            varying vec2 vertTexCoord;
            void main(void) {
                gl_FragColor = vec4(vertTexCoord, 0, 0.5);
            }";

        /// <summary>
        /// Multiplies the location-0 position by one MVP uniform, so the buffer must supply
        /// positions at attribute 0.
        /// </summary>
        public static string vertexShaderSource1 = @"
            #version 330 core

            // Input vertex data, different for all executions of this shader.
            layout(location = 0) in vec3 vertexPosition_modelspace;

            // Values that stay constant for the whole mesh.
            uniform mat4 MVP;

            void main()
            {
                // Output position of the vertex, in clip space : MVP * position
                gl_Position =  MVP * vec4(vertexPosition_modelspace, 1);
            }";

        /// <summary>
        /// Every fragment of a draw receives the same PickingColor, so all pixels covered by that
        /// draw hold one identical value.
        /// </summary>
        public static string FragmentShaderPicking = @"
            #version 330 core

            // Ouput data
            out vec4 color;

            // Values that stay constant for the whole mesh.
            uniform vec4 PickingColor;

            void main()
            {
                color = PickingColor;
            }";

        /// <summary>
        /// Halves x and y in object space before the fixed-function MVP, shrinking the model toward
        /// its local origin. z and w are left alone.
        /// </summary>
        public static string vertexShaderSource2 = @"
            void main(void)
            {
                vec4 a = gl_Vertex;
                a.x = a.x * 0.5;
                a.y = a.y * 0.5;
                gl_Position = gl_ModelViewProjectionMatrix * a;
            }";

        /// <summary>
        /// Every fragment gets the constant colour (0.0, 0.5, 0.8, 1.0).
        /// </summary>
        public static string fragmentShaderSource2 = @"
            void main (void)  
            {     
                gl_FragColor = vec4(0.0, 0.5, 0.8, 1.0);
                //gl_FragColor[1] = gl_FragColor[2] * 0.05; 
            }";

        /// <summary>
        /// Emits the three vertices of each input triangle unchanged as a 3-vertex strip, copying
        /// texCoord, normal and colour. The VertexData input block must match the previous stage's
        /// output block field for field.
        /// </summary>
        public static string geometryshader1 = @"#version 330 core
            layout (triangles) in;
            layout (triangle_strip, max_vertices = 3) out;

            in VertexData {
                vec2 texCoord;
                vec3 normal;
                vec3 color;
            } VertexIn[3];
 
            out VertexData {
                vec2 texCoord;
                vec3 normal;
                vec3 color;
            } VertexOut;

            void main()
            {
                for(int i = 0; i < gl_in.length(); i++)
                {
                    // copy attributes
                    gl_Position = gl_in[i].gl_Position;
                    VertexOut.normal = VertexIn[i].normal;
                    VertexOut.texCoord = VertexIn[i].texCoord;
                    VertexOut.color = VertexIn[i].color;
                    // done with the vertex
                    EmitVertex();
                }             
            }";
    }
}
