/*
 * Wraps one fixed-function OpenGL light and keeps its parameters in fields. Most property setters
 * and Set methods store the value and send it at once with GL.Light, so they need a current GL
 * context. The constructor only fills default colors without calling GL, so ApplySetting is what
 * sends the full set of parameters. ON enables the light and sends its position, plus the spot
 * direction for spot lights, from the public position and direction arrays. OpenGL transforms
 * these by the modelview matrix current at that call, so ON should follow the view transform. OFF
 * only disables the light.
 */
using OpenTK.Graphics.OpenGL;

namespace GLSharp
{
    /// <summary>
    /// 光
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class Light
    {
        #region フィールド
        /// <summary>
        /// This is read only in ON, so a change reaches OpenGL at the next ON.
        /// </summary>
        public float[] position;

        /// <summary>
        /// Spot lights send this as the spot direction. Directional lights send it negated as their
        /// position.
        /// </summary>
        public float[] direction;

        /// <summary>
        /// Homogeneous position sent to OpenGL. Its w component is set by LightType: 1 for
        /// positional and spot lights, 0 for directional lights.
        /// </summary>
        float[] glPos;

        /// <summary>
        /// A cutoff of 180 is OpenGL's value for no spot cone.
        /// </summary>
        float spot_CutOff = 180f;

        /// <summary>
        /// Linear and quadratic attenuation start at 0 and constant at 1, so light is unattenuated
        /// until changed.
        /// </summary>
        float constantAttenuation = 1f;
        #endregion

        #region プロパティ
        /// <summary>
        /// Fixed at construction, and every GL call in this class targets it.
        /// </summary>
        public LightName LightNum
        {
            get { return lightName; }
        }

        LightName lightName;

        LightType lightType;

        public LightType LightType
        {
            get { return lightType; }
            set
            {
                lightType = value;
                // Only the w of glPos changes here, and nothing is sent to OpenGL until ON.
                switch (lightType)
                {
                    case LightType.LightPoint:
                        glPos[3] = 1f;
                        break;
                    case LightType.SpotLight:
                        glPos[3] = 1f;
                        break;
                    case LightType.DirectionalLight:
                        glPos[3] = 0f;
                        break;
                }
            }
        }

        float[] diffuse;

        public float[] Diffuse
        {
            get { return diffuse; }
            set
            {
                diffuse = value;
                // The array is stored by reference, so SetDiffuse later writes into the caller's
                // array.
                GL.Light(lightName, LightParameter.Diffuse, diffuse);
            }
        }

        float[] ambient;

        public float[] Ambient
        {
            get { return ambient; }
            set
            {
                ambient = value;
                GL.Light(lightName, LightParameter.Ambient, ambient);
            }
        }

        float[] specular;

        public float[] Specular
        {
            get { return specular; }
            set
            {
                specular = value;
                GL.Light(lightName, LightParameter.Specular, specular);
            }
        }

        float spot_Exponent;
        public float SpotExponent
        {
            get { return spot_Exponent; }
            set
            {
                spot_Exponent = value;
                GL.Light(lightName, LightParameter.SpotExponent, spot_Exponent);
            }
        }

        public float SpotCutOff
        {
            get { return spot_CutOff; }
            set
            {
                spot_CutOff = value;
                GL.Light(lightName, LightParameter.SpotCutoff, spot_CutOff);
            }
        }

        public float ConstantAttenuation
        {
            get { return constantAttenuation; }
            set
            {
                constantAttenuation = value;
                GL.Light(lightName, LightParameter.ConstantAttenuation, constantAttenuation);
            }
        }

        float linearAttenuation;
        public float LinearAttenuation
        {
            get { return linearAttenuation; }
            set
            {
                linearAttenuation = value;
                GL.Light(lightName, LightParameter.LinearAttenuation, linearAttenuation);
            }
        }

        float quadraticAttenuation;
        public float QuadraticAttenuation
        {
            get { return quadraticAttenuation; }
            set
            {
                quadraticAttenuation = value;
                GL.Light(lightName, LightParameter.QuadraticAttenuation, quadraticAttenuation);
            }
        }
        #endregion

        #region コンストラクタ
        public Light(LightName lightName, LightType type, float x, float y, float z, float dx, float dy, float dz)
        {
            this.lightName = lightName;
            position = new float[] { x, y, z };
            // glPos must exist before LightType is assigned on the line below, because that setter
            // writes glPos[3].
            glPos = new float[] { position[0], position[1], position[2], 0f };
            direction = new float[] { dx, dy, dz };
            LightType = type;
            // These defaults stay local until ApplySetting or a setter sends them.
            specular = new float[]{1f, 1f, 1f, 1f};
            diffuse = new float[]{0.7f, 0.7f, 0.7f, 1f};
            ambient = new float[] { 0.2f, 0.2f, 0.2f, 1f };
        }
        #endregion

        #region メソッド
        /// <summary>
        /// Writes into the existing array in place, so an array passed earlier to Ambient is
        /// changed too.
        /// </summary>
        public void SetAmbient(float r, float g, float b, float a)
        {
            ambient[0] = r;
            ambient[1] = g;
            ambient[2] = b;
            ambient[3] = a;
            GL.Light(lightName, LightParameter.Ambient, ambient);
        }

        /// <summary>
        /// Scales the specular RGB and copies the specular alpha. For example, specular (1, 1, 1,
        /// 1) with 0.3 gives ambient (0.3, 0.3, 0.3, 1).
        /// </summary>
        public void SetAmbient(float ambient)
        {
            this.ambient[0] = specular[0] * ambient;
            this.ambient[1] = specular[1] * ambient;
            this.ambient[2] = specular[2] * ambient;
            this.ambient[3] = specular[3];
            GL.Light(lightName, LightParameter.Ambient, this.ambient);
        }

        public void SetDiffuse(float r, float g, float b, float a)
        {
            diffuse[0] = r;
            diffuse[1] = g;
            diffuse[2] = b;
            diffuse[3] = a;
            GL.Light(lightName, LightParameter.Diffuse, diffuse);
        }

        /// <summary>
        /// Scales the specular color the same way: specular (1, 1, 1, 1) with 0.7 gives diffuse
        /// (0.7, 0.7, 0.7, 1).
        /// </summary>
        public void SetDiffuse(float diffuse)
        {
            this.diffuse[0] = specular[0] * diffuse;
            this.diffuse[1] = specular[1] * diffuse;
            this.diffuse[2] = specular[2] * diffuse;
            this.diffuse[3] = specular[3];
            GL.Light(lightName, LightParameter.Diffuse, this.diffuse);
        }

        public void SetSpecular(float r, float g, float b, float a)
        {
            specular[0] = r;
            specular[1] = g;
            specular[2] = b;
            specular[3] = a;
            GL.Light(lightName, LightParameter.Specular, specular);
        }

        /// <summary>
        /// Sends every stored parameter except position and direction, which only ON sends.
        /// </summary>
        public void ApplySetting()
        {
            GL.Light(lightName, LightParameter.Ambient, ambient);
            GL.Light(lightName, LightParameter.Diffuse, diffuse);
            GL.Light(lightName, LightParameter.Specular, specular);
            GL.Light(lightName, LightParameter.ConstantAttenuation, constantAttenuation);
            GL.Light(lightName, LightParameter.LinearAttenuation, linearAttenuation);
            GL.Light(lightName, LightParameter.QuadraticAttenuation, quadraticAttenuation);
            GL.Light(lightName, LightParameter.SpotCutoff, spot_CutOff);
            // The cutoff above is sent for every type, but the exponent is sent only for spot
            // lights.
            if (LightType == LightType.SpotLight)
                GL.Light(lightName, LightParameter.SpotExponent, spot_Exponent);
        }

        public void ON()
        {
            // OpenTK gives LightName and EnableCap the same values for Light0 to Light7, so the
            // cast enables the matching light.
            GL.Enable((EnableCap)lightName);
            switch (lightType)
            {
                case LightType.LightPoint:
                    glPos[0] = position[0];
                    glPos[1] = position[1];
                    glPos[2] = position[2];
                    GL.Light(lightName, LightParameter.Position, glPos);
                    break;
                case LightType.SpotLight:
                    glPos[0] = position[0];
                    glPos[1] = position[1];
                    glPos[2] = position[2];
                    GL.Light(lightName, LightParameter.Position, glPos);
                    GL.Light(lightName, LightParameter.SpotDirection, direction);
                    break;
                // With w 0, OpenGL treats the position as the direction toward the light, so the
                // travel direction is negated. For example, (0, -1, 0) becomes (0, 1, 0, 0).
                case LightType.DirectionalLight:
                    glPos[0] = -direction[0];
                    glPos[1] = -direction[1];
                    glPos[2] = -direction[2];
                    GL.Light(lightName, LightParameter.Position, glPos);
                    break;
            }
        }
        public void OFF()
        {
            GL.Disable((EnableCap)lightName);
        }

        /// <summary>
        /// Maps Light0 to Light7 to 0 to 7 and any other value to -1.
        /// </summary>
        public static int LightNameToInt(LightName lightName)
        {
            int i = 0;
            switch (lightName)
            {
                case LightName.Light0:
                    i = 0;
                    break;
                case LightName.Light1:
                    i = 1;
                    break;
                case LightName.Light2:
                    i = 2;
                    break;
                case LightName.Light3:
                    i = 3;
                    break;
                case LightName.Light4:
                    i = 4;
                    break;
                case LightName.Light5:
                    i = 5;
                    break;
                case LightName.Light6:
                    i = 6;
                    break;
                case LightName.Light7:
                    i = 7;
                    break;
                default:
                    i = -1;
                    break;
            }
            return i;
        }

        public override string ToString()
        {
            return lightName.ToString();
        }
        #endregion
    }
}
